/*
 * Cuts the loaded map by a rectangle the user dragged. On a left-button release in Select mode it
 * asks for a target shapefile, creates a timestamped folder for it, and scans each open vector
 * layer for shapes that intersect the rectangle. Matches pass through classify_types_of_trace or
 * classify_types_of_point into a scratch layer. Each scratch shape is then routed by layer name
 * and dictionary title to a MegaShapes collector and written as a tab-separated .trk file. The
 * handler reads form state set elsewhere: old_rectPos, old_rectPos2, AMOUNT_of_open_files, the
 * last_* settings and the dicionario_* lookups.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using LorlaRel.RENNORIX;
using System.Net.NetworkInformation;
using System.IO;
using System.Dynamic;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ProgressBar;



namespace PreciseConverter
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Runs the whole cut synchronously on the UI thread once the mouse is released, so the
        /// form stays busy until every layer has been scanned and every file written. The guards at
        /// the top decide whether a cut happens at all: wrong viewer mode, a button other than
        /// left, an empty map or a zero-size rectangle each end the handler before any dialog is
        /// shown or any file is touched.
        /// </summary>
        private void GIS_MouseUp(object sender, MouseEventArgs e)
        {
            //verify if is operating on right mode
            if (this.GIS.Mode != DRAROVEL_ViewerMode.Select)
                return;
            //Guarantee Left Button
            if (e.Button != MouseButtons.Left)
                return;
            //Refresh project

            for (int i = 0; i < AMOUNT_of_open_files; i++)
            {
                // Only the first AMOUNT_of_open_files items are treated as user layers here; each
                // one is cast to DRAROVEL_LayerVector, so a map item of another type at those
                // positions would make the cast throw before the cut starts.
                ll = (DRAROVEL_LayerVector)this.GIS.Items[i];
                ll.DeselectAll();
            }
            // Repaints once after clearing selections, so highlights left by an earlier cut are
            // gone before the new rectangle is processed.
            GIS.InvalidateWholeMap();


            if (e.Button == MouseButtons.Right)
            {
                rdr.CanvasClearTransformation();
                return;
            }

            // With nothing loaded there is nothing to intersect, so the handler stops before the
            // save dialog appears.
            if (GIS.IsEmpty)
                return;

            // old_rectPos and old_rectPos2 are the two screen corners of the drag; if they match,
            // as with a plain click that did not move, the rectangle has no area and no cut is
            // attempted.
            if (old_rectPos2.X == old_rectPos.X && old_rectPos2.Y == old_rectPos.Y)
                return;



            //Creates new shape layer at the end of the project(after the .sgo)

            DRAROVEL_LayerSHP layer = new DRAROVEL_LayerSHP();
            // layer_noLabel is an in-memory layer that only hosts shapes created during the cut.
            // It is opened and given its two fields before any shape is created on it, and it is
            // passed to the classify helpers as a target.
            DRAROVEL_LayerVector layer_noLabel = new DRAROVEL_LayerVector();

            layer_noLabel.Open();
            layer_noLabel.AddField("OBJECTID", DRAROVEL_FieldType.Number, 11, 0);
            layer_noLabel.AddField("PJ_DESCR", DRAROVEL_FieldType.String, 80, 0);
            // These names matter later: the temporary layers are removed from the map by name
            // after the final shapefiles are added, so a rename here has to be matched in the
            // GIS.Delete calls at the end.
            layer.Name = "SHP_newFileLayer";
            layer_noLabel.Name = "newFileLayer";


            //3--------------SAVE NEW LAYER--------------
            saveFileDialog3.InitialDirectory = last_SHP_directory;

            // Everything below depends on the chosen file name. A cancelled dialog goes to the
            // else branch, which only sets the status text, so neither the settings file nor any
            // folder is written.
            if (saveFileDialog3.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder is stored before the settings are written, so the next dialog
                // opens in the same place.
                last_SHP_directory = Path.GetDirectoryName(saveFileDialog3.FileName);


                string appDataFolderPath3 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                appDataFolderPath3 = Path.Combine(appDataFolderPath3, "configPreciseConverter.ini");
                // Eleven remembered values are joined with "\n" and overwrite the settings file in
                // the user's application data folder. Their order is the line layout that any
                // reader of this file must follow, so new settings belong at the end.
                string lines3 = lastinputfilepath + "\n" + lastinputseparator + "\n" + lastoutputseparator + "\n" + lastinputfileformat + "\n" + lastoutputfileformat + "\n" + lastinputGCS + "\n" + lastinputPCS + "\n" + lastoutputGCS + "\n" + lastoutputPCS + "\n" + last_SGO_directory + "\n" + last_SHP_directory;
                System.IO.File.WriteAllText(appDataFolderPath3, lines3);

                // Refresh repaints the label at once; without it the message would not appear
                // until the handler returns, because the UI thread stays busy for the whole cut.
                Aviso_SGO.Text = "Cutting SGO, please wait";
                Aviso_SGO.Refresh();

                //Define folder for .SHP
                //------------------------------------------------------------------------------
                string[] newFolderName2 = new string[7];

                // Builds a folder name from the current date and time down to the minute, then an
                // underscore and the chosen file name without extension. The D2 format pads month,
                // day, hour and minute to two digits, so every stamp has the same width.
                DateTime today = System.DateTime.Today;
                newFolderName2[0] = today.Year.ToString();
                newFolderName2[1] = today.Month.ToString("D2");
                newFolderName2[2] = today.Day.ToString("D2");
                newFolderName2[3] = System.DateTime.Now.Hour.ToString("D2");
                newFolderName2[4] = System.DateTime.Now.Minute.ToString("D2");
                newFolderName2[5] = "_";
                newFolderName2[6] = System.IO.Path.GetFileNameWithoutExtension(saveFileDialog3.FileName);
                // For a chosen file "cut.shp" the result is four year digits, then two digits each
                // for month, day, hour and minute, then "_cut". Two cuts with the same name within
                // one minute therefore share a folder.
                string newFolderName3 = (String.Concat(newFolderName2));


                string directory3 = System.IO.Path.GetDirectoryName(saveFileDialog3.FileName);


                string targetPath2 = System.IO.Path.Combine(directory3, newFolderName3);
                // CreateDirectory does nothing when the folder already exists, so a repeated name
                // within the same minute reuses the folder instead of failing.
                System.IO.Directory.CreateDirectory(targetPath2);
                //------------------------------------------------------------------------------

                string targetFilePath2 = System.IO.Path.Combine(targetPath2, System.IO.Path.GetFileName(saveFileDialog3.FileName));

                // The output shapefile keeps the chosen file name but lives inside the new folder,
                // and every .trk file is later written next to it. It is saved here while it still
                // has no fields; the fields and shapes added below reach disk through the second
                // SaveAll at the end.
                layer.Path = targetFilePath2 = System.IO.Path.Combine(targetPath2, System.IO.Path.GetFileName(saveFileDialog3.FileName));
                layer.SaveAll();




                //If the traces will not have label do...
                //----------------------------------------------------------
                this.GIS.Add(layer_noLabel);
                // The second output shapefile collects the merged shapes that the MegaShapes
                // collectors save at the end. It is kept apart from layer, which holds one
                // labelled record per cut shape.
                DRAROVEL_LayerSHP layer_noLabelFile = new DRAROVEL_LayerSHP();
                layer_noLabelFile.Name = "layer_nolabelFile";

                // The same folder and file name with a "nolabel_" prefix, so choosing "cut.shp"
                // also produces "nolabel_cut.shp" beside it.
                layer_noLabelFile.Path = System.IO.Path.Combine(targetPath2, "nolabel_" + System.IO.Path.GetFileName(saveFileDialog3.FileName));
                layer_noLabelFile.SaveAll();


                // This in-memory layer exists to create shape_auxiliar, the polygon shared by
                // every collector below, and is removed from the map by its name near the end.
                DRAROVEL_LayerVector nolabel_file_layer = new DRAROVEL_LayerVector();
                nolabel_file_layer.Name = "Layer_noLabel";
                this.GIS.Add(nolabel_file_layer);
                //----------------------------------------------------------



                //Create fields to new file .SHP
                //--------------------------------------------------
                DRAROVEL_FieldType string_type = DRAROVEL_FieldType.Number;
                // Both output shapefiles use the same five-field layout: Color and Width are
                // Number fields of width 16, while Name, Type and Depth are String fields. The
                // variable string_type holds Number and value_type holds String, so the names do
                // not match the types they carry.
                DRAROVEL_FieldType value_type = DRAROVEL_FieldType.String;

                // Offsets scratch uids into layer's uids. Each scratch layer numbers its shapes
                // from 1, while layer keeps counting across all files, so this running total of
                // earlier scratch sizes lines the two up.
                Int64 Increment_UID_Trace = 0;
                // The rectangle corners are transformed from the first system, chosen by EPSG
                // code, into the second before the frame polygon is built. Both are form fields,
                // so code elsewhere that uses them sees these values once a cut has run.
                inPoint_system = DRAROVEL_CSFactory.ByEPSG(4674);
                outPoint_system = DRAROVEL_CSFactory.ByEPSG(31984);

                // Fields are added to layer after its first SaveAll; the five names must match the
                // SetField calls in the classification loop.
                layer.AddField("Color", string_type, 16, 0);
                layer.AddField("Width", string_type, 16, 0);
                layer.AddField("Name", value_type, 100, 0);
                layer.AddField("Type", value_type, 20, 0);
                layer.AddField("Depth", value_type, 20, 0);
                // layer_noLabelFile gets the same five fields, so the collectors' Save calls can
                // write records with the layout that layer uses.
                layer_noLabelFile.AddField("Color", string_type, 16, 0);
                layer_noLabelFile.AddField("Width", string_type, 16, 0);
                layer_noLabelFile.AddField("Name", value_type, 100, 0);
                layer_noLabelFile.AddField("Type", value_type, 20, 0);
                layer_noLabelFile.AddField("Depth", value_type, 20, 0);



                
                //Defining classify structures
                //--------------------------------------------------

                DRAROVEL_Shape shape_auxiliar = nolabel_file_layer.CreateShape(DRAROVEL_ShapeType.Polygon);
                // Each collector starts from the same shape_auxiliar instance. Shapes are added
                // through MergeShapesInOne with the trace file path, color, width, depth and a
                // name, and each collector writes into layer_noLabelFile when Save is called after
                // the loop. A title with no matching case adds nothing to any collector.
                MegaShapes Boia = new MegaShapes(shape_auxiliar);
                MegaShapes Colar_de_Amarra = new MegaShapes(shape_auxiliar);
                MegaShapes Conector_Poliéster = new MegaShapes(shape_auxiliar);
                MegaShapes Triplate = new MegaShapes(shape_auxiliar);
                MegaShapes Amarra = new MegaShapes(shape_auxiliar);

                MegaShapes Início_de_Ancoragem_Soterrada = new MegaShapes(shape_auxiliar);
                MegaShapes TDP_de_Ancoragem = new MegaShapes(shape_auxiliar);

                MegaShapes Âncora = new MegaShapes(shape_auxiliar);
                MegaShapes Torpedo = new MegaShapes(shape_auxiliar);
                MegaShapes Estaca = new MegaShapes(shape_auxiliar);
                MegaShapes Piggyback = new MegaShapes(shape_auxiliar);
                MegaShapes Poita = new MegaShapes(shape_auxiliar);
                MegaShapes Peso_Morto = new MegaShapes(shape_auxiliar);

                MegaShapes Amarra_metalica = new MegaShapes(shape_auxiliar);
                MegaShapes AmarraPoliéster = new MegaShapes(shape_auxiliar);
                MegaShapes AncoragemDuto = new MegaShapes(shape_auxiliar);

                MegaShapes Batimetria = new MegaShapes(shape_auxiliar);
                MegaShapes Boia_Abastecimento = new MegaShapes(shape_auxiliar);

                MegaShapes FibraOtico = new MegaShapes(shape_auxiliar);
                MegaShapes Projeto = new MegaShapes(shape_auxiliar);

                MegaShapes Antodo = new MegaShapes(shape_auxiliar);
                MegaShapes Cabeca_de_Tração = new MegaShapes(shape_auxiliar);
                MegaShapes Calçamento = new MegaShapes(shape_auxiliar);
                MegaShapes Dedo_Chines = new MegaShapes(shape_auxiliar);
                MegaShapes Manta_de_Concreto = new MegaShapes(shape_auxiliar);
                MegaShapes Uraduct = new MegaShapes(shape_auxiliar);

                MegaShapes CaixadeEmenda = new MegaShapes(shape_auxiliar);
                MegaShapes CaixadeJuncao = new MegaShapes(shape_auxiliar);
                MegaShapes ConectorCirurgico = new MegaShapes(shape_auxiliar);
                MegaShapes CaixaTerminal = new MegaShapes(shape_auxiliar);
                MegaShapes ConectorSS = new MegaShapes(shape_auxiliar);
                MegaShapes DutoHibrido = new MegaShapes(shape_auxiliar);
                MegaShapes CaboAco = new MegaShapes(shape_auxiliar);
                MegaShapes FibraOtico_Micro_Duto = new MegaShapes(shape_auxiliar);
                MegaShapes CruzamentoemFlexivel = new MegaShapes(shape_auxiliar);
                MegaShapes CruzamentoemRigido = new MegaShapes(shape_auxiliar);

                MegaShapes TDP_de_Flexivel = new MegaShapes(shape_auxiliar);
                MegaShapes TDP_de_Umbilical = new MegaShapes(shape_auxiliar);
                MegaShapes Loop = new MegaShapes(shape_auxiliar);
                MegaShapes Evento_no_Duto = new MegaShapes(shape_auxiliar);
                MegaShapes Inicio_de_Avaria = new MegaShapes(shape_auxiliar);
                MegaShapes Fim_de_Avaria = new MegaShapes(shape_auxiliar);
                MegaShapes Inicio_de_Duto_em_Balanço = new MegaShapes(shape_auxiliar);
                MegaShapes Fim_de_Duto_em_Balanço = new MegaShapes(shape_auxiliar);
                MegaShapes Inicio_de_Duto_Soterrado = new MegaShapes(shape_auxiliar);
                MegaShapes Fim_de_Duto_Soterrado = new MegaShapes(shape_auxiliar);
                MegaShapes Inicio_de_Trincheira = new MegaShapes(shape_auxiliar);
                MegaShapes Fim_de_Trincheira = new MegaShapes(shape_auxiliar);

                MegaShapes FlexivelMapeado = new MegaShapes(shape_auxiliar);
                MegaShapes FlexivelNmapeado = new MegaShapes(shape_auxiliar);
                MegaShapes FlexivelNaoMapeado = new MegaShapes(shape_auxiliar);
                MegaShapes Mangueira = new MegaShapes(shape_auxiliar);
                MegaShapes Riser = new MegaShapes(shape_auxiliar);

                MegaShapes GasodutoMapeado = new MegaShapes(shape_auxiliar);
                MegaShapes GasodutoNãoMapeado = new MegaShapes(shape_auxiliar);
                MegaShapes OleodutoMapeado = new MegaShapes(shape_auxiliar);
                MegaShapes OleodutoNãoMapeado = new MegaShapes(shape_auxiliar);
                MegaShapes OutrosRígidos = new MegaShapes(shape_auxiliar);
                MegaShapes OutrosRígidosNãoMapeados = new MegaShapes(shape_auxiliar);
                MegaShapes Spool = new MegaShapes(shape_auxiliar);

                MegaShapes Outros_Equipamentos = new MegaShapes(shape_auxiliar);
                MegaShapes SubseaManifoldPONTO = new MegaShapes(shape_auxiliar);
                MegaShapes PLET = new MegaShapes(shape_auxiliar);
                MegaShapes PLEM = new MegaShapes(shape_auxiliar);
                MegaShapes ESDV = new MegaShapes(shape_auxiliar);
                MegaShapes SubseaBoostingSystems = new MegaShapes(shape_auxiliar);
                MegaShapes Templates = new MegaShapes(shape_auxiliar);
                MegaShapes OutrosEquipamentos = new MegaShapes(shape_auxiliar);
                MegaShapes OutrosCabos = new MegaShapes(shape_auxiliar);

                MegaShapes Naufragado = new MegaShapes(shape_auxiliar);
                MegaShapes Obstaculos = new MegaShapes(shape_auxiliar);
                MegaShapes Sucata = new MegaShapes(shape_auxiliar);
                MegaShapes Obstaculo_Linear = new MegaShapes(shape_auxiliar);

                MegaShapes Projetosdedutoflexivel = new MegaShapes(shape_auxiliar);
                MegaShapes Projetosdedutosrigidos = new MegaShapes(shape_auxiliar);
                MegaShapes ProjetodemanifoldePLEM = new MegaShapes(shape_auxiliar);
                MegaShapes Projetodeplataformasfixas = new MegaShapes(shape_auxiliar);
                MegaShapes ProjetodeCaboFibraOptica = new MegaShapes(shape_auxiliar);
                MegaShapes OutrosProjetos = new MegaShapes(shape_auxiliar);
                MegaShapes ProjetosGerais = new MegaShapes(shape_auxiliar);

                // The remaining collectors include some that are saved at the end but receive no
                // shapes in this handler, such as Esda and boiaMergulho.
                MegaShapes node = new MegaShapes(shape_auxiliar);
                MegaShapes Esda = new MegaShapes(shape_auxiliar);
                MegaShapes pocos = new MegaShapes(shape_auxiliar);
                MegaShapes Pocos_Sinalizacao = new MegaShapes(shape_auxiliar);
                MegaShapes boiaMergulho = new MegaShapes(shape_auxiliar);
                // Set per iteration: "FRAME" on the final pass, otherwise the current layer's
                // name. The initials for .trk names are built from it.
                string layer_name = "";
                DRAROVEL_Point bufferPoint_lefttop = new DRAROVEL_Point();
                DRAROVEL_Point bufferPoint_righttop = new DRAROVEL_Point();
                DRAROVEL_Point bufferPoint_rightbottom = new DRAROVEL_Point();
                //--------------------------------------------------

                //Para cada arquivo (.shp,.kml,etc) aberto na interface:
                //-----------------------------------------------------
                int stop = ((int)AMOUNT_of_open_files);
                // The loop below runs from 0 to AMOUNT_of_open_files inclusive, so the bar's
                // Maximum equals the final value of i and reaches full on the frame pass.
                progressBar1.Maximum = (int)(stop);

                // Iterates one step past the user layers. Passes 0 to AMOUNT_of_open_files minus
                // one process layer i; the pass where i equals AMOUNT_of_open_files only writes
                // the frame polygon built from the transformed corners.
                for (int i = 0; i <= (int)AMOUNT_of_open_files; i++)
                {
                    progressBar1.Value = i;
                    progressBar1.Refresh();
                    //Acha Ponto
                    ll = (DRAROVEL_LayerVector)this.GIS.Get("Points");
                    // The Points layer is locked while its marker shape is built and unlocked
                    // afterward. The shape is deleted again at the end of the pass, so each pass
                    // adds and removes its own marker.
                    ll.Lock();
                    // ScreenToMap converts the stored pixel corner into map coordinates; the
                    // rectangle is re-derived on every pass from the same two screen points, so
                    // each layer is cut by the same area.
                    DRAROVEL_Point Up_left_Point = this.GIS.ScreenToMap(old_rectPos);
                    DRAROVEL_Shape shpPoint = ll.CreateShape(DRAROVEL_ShapeType.MultiPoint);
                    shpPoint.Params.Marker.Size = 0;
                    // Only the extent is locked while the first corner is added. The marker size
                    // is 0, so the two points stay invisible on screen.
                    shpPoint.Lock(DRAROVEL_Lock.Extent);
                    shpPoint.AddPart();
                    shpPoint.AddPoint(Up_left_Point);
                    shpPoint.Unlock();

                    // The second drag corner is reused by value for the marker's second point, so
                    // the marker holds both opposite corners of the rectangle.
                    Up_left_Point = this.GIS.ScreenToMap(old_rectPos2);
                    shpPoint.AddPoint(Up_left_Point);
                    ll.Unlock();



                    //Acha Buffer
                    DRAROVEL_Point Bottom_left_Point = this.GIS.ScreenToMap(old_rectPos);
                    // RevertShapes drops pending edits on the Buffers layer before the search
                    // rectangle is added. The new shape is what FindFirst uses as the intersect
                    // geometry.
                    ll = (DRAROVEL_LayerVector)this.GIS.Get("Buffers");
                    ll.RevertShapes();
                    DRAROVEL_Point Bottom_right_Point = this.GIS.ScreenToMap(old_rectPos2);
                    // Builds the rectangle from the two drag corners. With corners (10, 50) and
                    // (30, 20) the points run (10, 50), (10, 20), (30, 20), (30, 50), giving all
                    // four corners whichever direction the user dragged.
                    DRAROVEL_Shape shpBuffer = ll.CreateShape(DRAROVEL_ShapeType.MultiPatch);
                    shpBuffer.AddPart();
                    shpBuffer.AddPoint(Bottom_left_Point);
                    shpBuffer.AddPoint(DRAROVEL_Utils.GisPoint(Bottom_left_Point.X, Bottom_right_Point.Y));
                    shpBuffer.AddPoint(Bottom_right_Point);
                    shpBuffer.AddPoint(DRAROVEL_Utils.GisPoint(Bottom_right_Point.X, Bottom_left_Point.Y));



                    //Para cada item do arquivo checar se está dentro do BUFFER do mapa
                    //-----------------------------------------------------------------
                    ll = (DRAROVEL_LayerVector)this.GIS.Items[i];

                    // A missing item at index i abandons the cut after the output files and folder
                    // already exist but before the collectors save, so partial results stay on
                    // disk.
                    if (ll == null)
                    {
                        GIS.InvalidateWholeMap();
                        return;
                    }

                    // Polygon layers and inactive layers are skipped entirely. Skipped passes also
                    // skip the Increment_UID_Trace update and the marker deletion at the end of
                    // the block.
                    if (ll.DefaultShapeType.ToString() != "Polygon" && ll.Active == true)
                    {


                        //Unselect all traces inside polytrace file
                        ll.DeselectAll();


                        // Fresh scratch layer for this pass. The classify helpers receive it, and
                        // its uids drive the dictionary lookups and .trk writing below, so it has
                        // to be new on each pass for uids to start again at 1.
                        DRAROVEL_LayerVector newfile_layer = new DRAROVEL_LayerVector();
                        newfile_layer.Name = "newlayer";
                        newfile_layer.AddField("OBJECTID", DRAROVEL_FieldType.Number, 11, 0);
                        newfile_layer.AddField("PJ_DESCR", DRAROVEL_FieldType.String, 80, 0);
                        newfile_layer.AddField("FF_TIPO", DRAROVEL_FieldType.String, 254, 0);
                        newfile_layer.AddField("FR_DESCR", DRAROVEL_FieldType.String, 254, 0);
                        newfile_layer.AddField("FO_DESCR", DRAROVEL_FieldType.String, 240, 0);
                        newfile_layer.AddField("OP_TIPO", DRAROVEL_FieldType.String, 240, 0);

                        // Repaints before locking the map, so the most recently opened file is
                        // drawn before the search starts.
                        GIS.InvalidateWholeMap();// espera ate sistema mostrar o ultimo arquivo aberto
                        // The map stays locked during the search and classification and is
                        // unlocked after the inner block.
                        this.GIS.Lock();




                        //Verifica quais itens do arquivo de traçado estão dentro do mapa-recorte
                        //-----------------------------------------------------------------            
                        {

                            // The corners are transformed on every pass, but only the frame pass
                            // uses rect1 to rect4 here. Order: first corner, mixed corner, second
                            // corner, other mixed corner, so consecutive points are adjacent edges
                            // of the rectangle.
                            rect1 = outPoint_system.FromCS(inPoint_system, Bottom_left_Point);
                            rect2 = outPoint_system.FromCS(inPoint_system, new DRAROVEL_Point(Bottom_right_Point.X, Bottom_left_Point.Y));
                            rect3 = outPoint_system.FromCS(inPoint_system, Bottom_right_Point);
                            rect4 = outPoint_system.FromCS(inPoint_system, new DRAROVEL_Point(Bottom_left_Point.X, Bottom_right_Point.Y));
                            // The frame pass: no layer is searched. A closed polygon of the
                            // transformed corners is written to both the scratch layer and the
                            // output shapefile, and layer_name becomes "FRAME".
                            if (i == AMOUNT_of_open_files)//Escreve Texto no arquivo final
                            {
                                layer_name = "FRAME";

                                // shape_auxilar is created on layer_noLabel. The null-conditional
                                // calls skip the points if creation returns null, but the shape is
                                // still passed to both AddShape calls.
                                DRAROVEL_Shape shape_auxilar = layer_noLabel.CreateShape(DRAROVEL_ShapeType.Polygon);
                                shape_auxilar?.AddPart();
                                shape_auxilar?.AddPoint(rect1);
                                shape_auxilar?.AddPoint(rect2);
                                shape_auxilar?.AddPoint(rect3);
                                shape_auxilar?.AddPoint(rect4);
                                // The first corner is added again to close the ring, so the
                                // polygon has five points with equal first and last.
                                shape_auxilar?.AddPoint(rect1);
                                // The same shape goes into both layers. Scratch uid 1 then maps to
                                // this frame record in layer when the .trk loop runs for this
                                // pass.
                                newfile_layer.AddShape(shape_auxilar);
                                layer.AddShape(shape_auxilar);
                            }
                            else
                            {

                                // Passed to classify_types_of_trace unchanged, so traces in this
                                // handler are always classified with labels enabled.
                                bool labelBool = true;

                                layer_name = ll.Name;

                                //Verificar a seleção de itens por buffer
                                DRAROVEL_Shape shp;
                                // FindFirst and FindNext walk ll's shapes whose geometry
                                // intersects the buffer rectangle, limited first by its extent.
                                // Each case must call FindNext, or the while loop would never
                                // advance.
                                shp = ll.FindFirst(shpBuffer.Extent, "", shpBuffer, DRAROVEL_Utils.GIS_RELATE_INTERSECT());

                                while (shp != null)
                                {
                                    // Dispatch uses the layer's default type, not each shape's
                                    // type. A layer whose default type is Polygon never reaches
                                    // this switch because of the earlier filter, so in practice
                                    // only Arc and Point layers classify shapes.
                                    switch (ll.DefaultShapeType.ToString())
                                    {
                                        case "Polygon":
                                        case "Arc":
                                            shp.IsSelected = true;
                                            // Marks the shape as selected, so the cut is visible
                                            // on the map, then hands it to classify_types_of_trace
                                            // with the scratch layer, the no-label layer and the
                                            // output shapefile as targets.
                                            classify_types_of_trace(labelBool, shp, newfile_layer, (DRAROVEL_LayerVector)layer_noLabel, layer);
                                            shp = ll.FindNext();
                                            break;

                                        case "Point":

                                            shp.IsSelected = true;
                                            // Point shapes go through classify_types_of_point with
                                            // the same three target layers but without the label
                                            // flag.
                                            classify_types_of_point(shp, newfile_layer, (DRAROVEL_LayerVector)layer_noLabel, layer);
                                            shp = ll.FindNext();
                                            break;

                                        // Other shape types are still stepped over with FindNext;
                                        // they are neither selected nor classified.
                                        default:
                                            shp = ll.FindNext();
                                            break;
                                    }

                                }

                            }

                        }
                        // Unlocked here, after the search and before the .trk files are written,
                        // so the map can redraw the selections.
                        this.GIS.Unlock();




                        //Classify traces from newfile_layer to .SHP file
                        //-----------------------------------------------
                        for (Int64 j = 1; j <= newfile_layer.GetLastUid(); j++)
                        {
                            // Defaults used only if no case assigns them. Most branches overwrite
                            // all three through define_color_width_type(j) before they are used.
                            string depth = "track";
                            string color = "1";
                            int width = 7;
                            // Scratch uids start at 1 and run up to GetLastUid, so j is both the
                            // scratch uid and the key for the dicionario_* lookups below.
                            var shp3 = newfile_layer.GetShape(j);

                            //Initials of the layer name to name new .trk files
                            string filename_file_name;
                            // Builds initials from layer_name: its first letter plus the letter
                            // after each underscore. For "DUTO_FLEXIVEL_UMBILICAL" this gives
                            // "DFU", so uid 3 becomes "DFU3.trk" in branches that name files by
                            // initials. A name that is empty would make the Substring call throw.
                            int index_file_name = layer_name.IndexOf('_');
                            string A2 = layer_name.Substring(0, 1);

                            while (index_file_name != -1)
                            {
                                A2 += layer_name.Substring(index_file_name + 1, 1);
                                index_file_name = layer_name.IndexOf('_', index_file_name + 1);
                            }



                            // Starts as a pair of empty strings for each uid. Branches that never
                            // do a dictionary lookup pass this empty Item2 on as the shape name.
                            Tuple<string, string> tuple_aux = new Tuple<string, string>("", "");
                            string fileName_cutted;
                            string titulo;
                            // Routes by the exact layer name; a layer whose name has no case only
                            // gets an initials-based file name and is not merged into any
                            // collector.
                            switch (ll.Name)
                            {
                                case "ANC_ACESSORIOS":
                                    // Looked up by the scratch uid, so this branch relies on the
                                    // classify step having stored a title under j. Item2 of the
                                    // pair is the title that picks the collector.
                                    tuple_aux =  dicionario_anc_acessorios[j];
                                    titulo = tuple_aux.Item2;
                                    // Strips accents for the file name: FormD splits accented
                                    // letters into base letter plus combining mark, the regex
                                    // removes the marks and FormC recomposes. "Cabeça de Tração"
                                    // with uid 2 becomes "Cabeca de Tracao_2.trk".
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";

                                    switch (titulo)
                                    {
                                        // Titles must match exactly, including case and accents;
                                        // an unmatched title in this branch still gets a .trk file
                                        // but is merged into no collector.
                                        case "Boia":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Boia.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            } break;
                                        case "Colar de Amarra":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Colar_de_Amarra.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Conector Poliéster":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Conector_Poliéster.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Triplate":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Triplate.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "DUTO_ACESSORIO":
                                    tuple_aux = dicionario_duto_acessorio[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";

                                    switch (titulo)
                                    {
                                        case "Anodo":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Antodo.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Cabeça de Tração":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Cabeca_de_Tração.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Calçamento":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Calçamento.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Dedo Chinês":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Dedo_Chines.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Manta de Concreto":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Manta_de_Concreto.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Uraduct":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Uraduct.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "ANC_EVENTO":
                                    tuple_aux = dicionario_anc_evento[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";

                                    switch (titulo)
                                    {
                                        case "Início de Ancoragem Soterrada":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Início_de_Ancoragem_Soterrada.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        // Both the start and the end title of this branch merge
                                        // into the Início_de_Ancoragem_Soterrada collector.
                                        case "Fim de Ancoragem Soterrada":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Início_de_Ancoragem_Soterrada.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "TDP de Ancoragem":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                TDP_de_Ancoragem.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "BATIMETRIA":
                                    tuple_aux = dicionario_batimetria[j];
                                    // Bathymetry titles are used as file names as they are, with
                                    // no accent stripping, and every shape in this branch goes to
                                    // the one Batimetria collector.
                                    filename_file_name = tuple_aux.Item2;
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    Batimetria.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                    break;
                                case "EQ_PLANTAS":
                                    tuple_aux = dicionario_eq_plantas[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "ESDV":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                ESDV.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Template":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Templates.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Subsea Manifold":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                SubseaManifoldPONTO.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Pipeline End Termination (PLET)":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                PLET.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Pipeline End Manifold (PLEM)":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                PLEM.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Subsea Boosting Systems (MOBO)":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                SubseaBoostingSystems.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        // Any equipment title not listed above falls back to the
                                        // OutrosEquipamentos collector, so this branch merges
                                        // every shape it sees.
                                        default:
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                OutrosEquipamentos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "ANC_FIXACAO":
                                    tuple_aux = dicionario_anc_fixacao[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "Âncora":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Âncora.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Torpedo":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Torpedo.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Estaca":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Estaca.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Piggyback":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Piggyback.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Poita":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Poita.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Peso Morto":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Peso_Morto.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "ANC_LINHA":
                                    tuple_aux = dicionario_anc_linha[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "AMARRA":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Amarra_metalica.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "AMARRA POLIÉSTER":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                AmarraPoliéster.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "ANCORAGEM DE DUTO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                AncoragemDuto.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "EQ_OUTROS":
                                    tuple_aux = dicionario_eq_outros[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // Every shape from this layer goes to Outros_Equipamentos
                                    // without checking the title, though the title still names the
                                    // file.
                                    Outros_Equipamentos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                    break;
                                case "BOIA_ABASTECIMENTO":
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // No dictionary lookup happens in this branch, so the file is
                                    // named by initials plus uid and the name passed to the
                                    // collector is the empty Item2.
                                    Boia_Abastecimento.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                    break;
                                case "CABO_FIBRA_OTICA":
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    // The file name is set from initials before the lookup, so the
                                    // title only picks the collector here.
                                    tuple_aux = dicionario_cabo_fibra_otica[j];
                                    titulo = tuple_aux.Item2;

                                    switch (titulo)
                                    {
                                        case "PROJETO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Projeto.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        // The second case and the default both merge into
                                        // FibraOtico with the fixed name "FibraOtico" in place of
                                        // the title; only "PROJETO" keeps its title and goes to
                                        // Projeto.
                                        case "PETROBRAS":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                FibraOtico.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, "FibraOtico");
                                            }
                                            break;
                                        default:
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                FibraOtico.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, "FibraOtico");
                                            }
                                            break;
                                    }

                                    break;
                                case "UM_PLANTA":
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // Each shape here goes to node under the fixed name
                                    // "Plataforma", and the file is named by initials.
                                    node.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, "Plataforma");
                                    break;

                                case "DUTO_CONEXAO":
                                    tuple_aux = dicionario_duto_conexao[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "Caixa de Emenda":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixadeEmenda.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Caixa de Junção":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixadeJuncao.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        // Several connector titles in this branch share the
                                        // CaixadeEmenda collector: the rigid connector, the T
                                        // connector, the Y branch and the flange.
                                        case "Conector Rígido":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixadeEmenda.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Caixa Terminal":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixaTerminal.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        // The flexible connector title shares CaixaTerminal with
                                        // the terminal box title.
                                        case "Conector Flexível":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixaTerminal.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Conector T":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixadeEmenda.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Derivação Y":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixadeEmenda.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Flange":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CaixadeEmenda.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "DUTO_CRUZAMENTO":
                                    tuple_aux = dicionario_duto_cruzamento[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "Cruzamento de Flexível":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CruzamentoemFlexivel.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Cruzamento de Rígido":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                CruzamentoemRigido.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "DUTO_EVENTO":
                                    tuple_aux = dicionario_duto_evento[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "Loop":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Loop.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Evento no Duto":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Evento_no_Duto.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Fim de Avaria":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Fim_de_Avaria.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "TDP de Flexível":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                TDP_de_Flexivel.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "TDP de Umbilical":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                TDP_de_Umbilical.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Início de Avaria":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Inicio_de_Avaria.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Fim de Trincheira":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Fim_de_Trincheira.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Início de Trincheira":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Inicio_de_Trincheira.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Fim de Duto Soterrado":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Fim_de_Duto_Soterrado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Fim de Duto em Balanço":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Fim_de_Duto_em_Balanço.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Início de Duto Soterrado":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Inicio_de_Duto_Soterrado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Início de Duto em Balanço":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Inicio_de_Duto_em_Balanço.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "DUTO_FLEXIVEL_UMBILICAL":
                                    tuple_aux = dicionario_duto_flexivel_umbilical[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "FLEXÍVEL":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                FlexivelMapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "FLEXÍVEL NÃO MAPEADO TRAÇO E PONTO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                FlexivelNmapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "FLEXÍVEL NÃO MAPEADO XYZ":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                FlexivelNaoMapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "MANGUEIRA":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Mangueira.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "RISER":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Riser.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;

                                    }
                                    break;
                                case "DUTO_RIGIDO":
                                    tuple_aux = dicionario_duto_rigido[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "GASODUTO NÃO MAPEADO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                GasodutoNãoMapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "OLEODUTO NÃO MAPEADO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                OleodutoNãoMapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "OUTROS RÍGIDOS":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                OutrosRígidos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "SPOOL":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Spool.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "OUTROS RÍGIDOS NÃO MAPEADOS":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                OutrosRígidosNãoMapeados.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "GASODUTO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                GasodutoMapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "OLEODUTO":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                OleodutoMapeado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "EQ_ANM":
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // No lookup here, so OutrosCabos receives the empty Item2 as
                                    // the name and the file is named by initials.
                                    OutrosCabos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                    break;
                                case "POCOS":
                                    tuple_aux = dicionario_pocos[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // Every well shape goes to pocos with its looked-up title; the
                                    // file name is the accent-stripped title plus uid.
                                    pocos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                    break;
                                case "PROJETOS":
                                    // Project files use a fixed "Projeto_" prefix, so uid 4 gives
                                    // "Projeto_4.trk" whatever the title. Unlisted titles fall
                                    // back to ProjetosGerais.
                                    fileName_cutted = "Projeto_" + j.ToString() + ".trk";
                                    tuple_aux = dicionario_projetos[j];
                                    titulo = tuple_aux.Item2;
                                    switch (titulo)
                                    {
                                        case "Projeto de duto flexivel":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Projetosdedutoflexivel.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Projeto de dutos rigidos":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Projetosdedutosrigidos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Projeto de manifold e PLEM":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                ProjetodemanifoldePLEM.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Projeto de plataformas fixas":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Projetodeplataformasfixas.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Projeto de Cabo de Fibra Optica":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                ProjetodeCaboFibraOptica.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Outros projetos":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                OutrosProjetos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        default:
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                ProjetosGerais.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "OBSTACULO_LINEAR":
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // Linear obstacles get a fixed collector name and an
                                    // initials-based file name.
                                    Obstaculo_Linear.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, "Obstaculo_Linear");
                                    break;
                                case "OBSTACULO_PONTUAL":
                                    tuple_aux = dicionario_obstaculo_pontual[j];
                                    titulo = tuple_aux.Item2;
                                    filename_file_name = titulo.Normalize(NormalizationForm.FormD);
                                    filename_file_name = new System.Text.RegularExpressions.Regex("[\\p{IsCombiningDiacriticalMarks}]").Replace(filename_file_name, string.Empty).Normalize(NormalizationForm.FormC);
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = filename_file_name + "_" + j.ToString() + ".trk";
                                    switch (titulo)
                                    {
                                        case "Sucata":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Sucata.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Obstáculo":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Obstaculos.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                        case "Naufragado":
                                            {
                                                (color, width, depth) = define_color_width_type(j);
                                                Naufragado.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, tuple_aux.Item2);
                                            }
                                            break;
                                    }
                                    break;
                                case "POCOS_SINALIZACAO":
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    (color, width, depth) = define_color_width_type(j);
                                    // Merged under the fixed name "Pocos_Sinalizacao", with the
                                    // file named by initials.
                                    Pocos_Sinalizacao.MergeShapesInOne(shp3, targetFilePath2, color, width, depth, "Pocos_Sinalizacao");
                                    break;
                                default:
                                    // Name of the trace to be displayed when imported into the layer
                                    fileName_cutted = A2 + j.ToString() + ".trk";
                                    // Unknown layer names, the frame pass ("FRAME" gives "F")
                                    // among them, still get a .trk file named by initials and uid
                                    // but feed no collector.
                                    break;
                            }

                            // Each .trk file goes into the same timestamped folder as the output
                            // shapefile.
                            string completeWay = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(targetFilePath2), fileName_cutted);

                            shp3.GetPartSize(0);


                            // Writes every point of every part of the shape in order; a shape with
                            // several parts ends up in one file with no separator between parts.
                            for (int part = 0; part < shp3.GetNumParts(); part++)
                            {

                                for (int point = 0; point < shp3.GetPartSize(part); point++)
                                {
                                    // The file is opened in append mode for each single point and
                                    // closed again. An existing file with the same name, for
                                    // example from another cut in the same minute, is extended
                                    // rather than replaced.
                                    using (StreamWriter w = File.AppendText(completeWay))
                                    {
                                        DRAROVEL_Point loc = shp3.GetPoint(part, point);
                                        // Each line is X, Y and two literal "0.00" columns
                                        // separated by tabs, with two decimals and a '.' separator
                                        // whatever the user's culture. X 512345.678 is written as
                                        // "512345.68".
                                        string pointLine = loc.X.ToString("F2", CultureInfo.InvariantCulture) + "\t" + loc.Y.ToString("F2", CultureInfo.InvariantCulture) + "\t" + "0.00" + "\t" + "0.00";




                                        // Only the very first point of the file carries the style
                                        // suffix. With width 7 and color "1" the line ends in "
                                        // /7,-1".
                                        if (point == 0 && part == 0)
                                        {
                                            (color, width, depth) = define_color_width_type(j);
                                            string Cabecalho = "/" + width + "," + "-" + color;
                                            pointLine = pointLine + " " + Cabecalho;
                                        }

                                        w.WriteLine(pointLine);

                                    }
                                }

                            }


                            // Maps scratch uid j to the matching record in layer by adding the
                            // sizes of the scratch layers from earlier passes. If the first
                            // processed file produced 5 shapes, uid 1 of the second maps to record
                            // 6. This depends on layer receiving exactly one shape per scratch
                            // shape, in the same order.
                            DRAROVEL_Shape shp2 = (layer as DRAROVEL_LayerVector).GetShape(j + Increment_UID_Trace);
                            // Writes the record: Color gets the width number, Width gets "-" plus
                            // the color, Name gets the .trk file name, Type gets the depth value
                            // and Depth is left empty.
                            shp2.SetField("Color", width);
                            shp2.SetField("Width", "-" + color);
                            shp2.SetField("Name", fileName_cutted);
                            shp2.SetField("Type", depth);
                            shp2.SetField("Depth", "");


                        }
                        //No final de cada loop: "Increment_UID_Trace = sum(Increment_UID_Trace, (Int64)newfile_layer.GetLastUid())"
                        Increment_UID_Trace += (Int64)newfile_layer.GetLastUid();// Primeiro Loop +0, Segundo Loop + Tamanho do primeiro arquivo, n Loop + Tamanho do (n-1) Loop

                        // Removes this pass's search aids so the next pass can add its own marker
                        // and rectangle.
                        ll = (DRAROVEL_LayerVector)this.GIS.Get("Points");
                        // Deletes the item at index 1 of the layer; the existing comment says this
                        // removes the entry that follows it in the list.
                        ll.Delete(1);//sempre deltar 1 por que deleta ponto seguinte a ele mesmo na lista
                        // Same cleanup for the rectangle layer, looked up here as "buffers".
                        ll = (DRAROVEL_LayerVector)this.GIS.Get("buffers");
                        ll.Delete(1);

                        
                    }



                }
                //--------------------------------

                Boia.Save(layer_noLabelFile);
                // Each collector writes its merged shapes into layer_noLabelFile. These calls run
                // once, after every file has been processed, so each collector holds the shapes
                // from all layers before it is saved.
                Colar_de_Amarra.Save(layer_noLabelFile);
                Conector_Poliéster.Save(layer_noLabelFile);
                Triplate.Save(layer_noLabelFile);
                Amarra.Save(layer_noLabelFile);
                Início_de_Ancoragem_Soterrada.Save(layer_noLabelFile);
                TDP_de_Ancoragem.Save(layer_noLabelFile);
                Âncora.Save(layer_noLabelFile);
                Torpedo.Save(layer_noLabelFile);
                Estaca.Save(layer_noLabelFile);
                Piggyback.Save(layer_noLabelFile);
                Poita.Save(layer_noLabelFile);
                Peso_Morto.Save(layer_noLabelFile);
                Amarra_metalica.Save(layer_noLabelFile);
                AmarraPoliéster.Save(layer_noLabelFile);
                AncoragemDuto.Save(layer_noLabelFile);
                Batimetria.Save(layer_noLabelFile);
                Boia_Abastecimento.Save(layer_noLabelFile);
                FibraOtico.Save(layer_noLabelFile);
                Projeto.Save(layer_noLabelFile);
                Antodo.Save(layer_noLabelFile);
                Cabeca_de_Tração.Save(layer_noLabelFile);
                Calçamento.Save(layer_noLabelFile);
                Dedo_Chines.Save(layer_noLabelFile);
                Manta_de_Concreto.Save(layer_noLabelFile);
                Uraduct.Save(layer_noLabelFile);
                CaixadeEmenda.Save(layer_noLabelFile);
                CaixadeJuncao.Save(layer_noLabelFile);
                ConectorCirurgico.Save(layer_noLabelFile);
                CaixaTerminal.Save(layer_noLabelFile);
                ConectorSS.Save(layer_noLabelFile);
                DutoHibrido.Save(layer_noLabelFile);
                CaboAco.Save(layer_noLabelFile);
                FibraOtico_Micro_Duto.Save(layer_noLabelFile);
                CruzamentoemFlexivel.Save(layer_noLabelFile);
                CruzamentoemRigido.Save(layer_noLabelFile);
                TDP_de_Flexivel.Save(layer_noLabelFile);
                TDP_de_Umbilical.Save(layer_noLabelFile);
                Loop.Save(layer_noLabelFile);
                Evento_no_Duto.Save(layer_noLabelFile);
                Inicio_de_Avaria.Save(layer_noLabelFile);
                Fim_de_Avaria.Save(layer_noLabelFile);
                Inicio_de_Duto_em_Balanço.Save(layer_noLabelFile);
                Fim_de_Duto_em_Balanço.Save(layer_noLabelFile);
                Inicio_de_Duto_Soterrado.Save(layer_noLabelFile);
                Fim_de_Duto_Soterrado.Save(layer_noLabelFile);
                Inicio_de_Trincheira.Save(layer_noLabelFile);
                Fim_de_Trincheira.Save(layer_noLabelFile);
                FlexivelMapeado.Save(layer_noLabelFile);
                // Some collectors appear more than once in this list, so Save is called on them
                // repeatedly; any change to Save has to allow for that.
                Riser.Save(layer_noLabelFile);
                FlexivelNmapeado.Save(layer_noLabelFile);
                FlexivelNaoMapeado.Save(layer_noLabelFile);
                Mangueira.Save(layer_noLabelFile);
                Riser.Save(layer_noLabelFile);
                GasodutoMapeado.Save(layer_noLabelFile);
                GasodutoNãoMapeado.Save(layer_noLabelFile);
                OleodutoMapeado.Save(layer_noLabelFile);
                OleodutoNãoMapeado.Save(layer_noLabelFile);
                OutrosRígidos.Save(layer_noLabelFile);
                OutrosRígidosNãoMapeados.Save(layer_noLabelFile);
                Spool.Save(layer_noLabelFile);
                Outros_Equipamentos.Save(layer_noLabelFile);
                SubseaManifoldPONTO.Save(layer_noLabelFile);
                PLET.Save(layer_noLabelFile);
                PLEM.Save(layer_noLabelFile);
                ESDV.Save(layer_noLabelFile);
                SubseaBoostingSystems.Save(layer_noLabelFile);
                Templates.Save(layer_noLabelFile);
                OutrosEquipamentos.Save(layer_noLabelFile);
                OutrosCabos.Save(layer_noLabelFile);
                Obstaculo_Linear.Save(layer_noLabelFile);
                Naufragado.Save(layer_noLabelFile);
                Obstaculos.Save(layer_noLabelFile);
                Sucata.Save(layer_noLabelFile);
                Obstaculo_Linear.Save(layer_noLabelFile);
                Projetosdedutoflexivel.Save(layer_noLabelFile);
                Projetosdedutosrigidos.Save(layer_noLabelFile);
                ProjetodemanifoldePLEM.Save(layer_noLabelFile);
                Projetodeplataformasfixas.Save(layer_noLabelFile);
                ProjetodeCaboFibraOptica.Save(layer_noLabelFile);
                OutrosProjetos.Save(layer_noLabelFile);
                ProjetosGerais.Save(layer_noLabelFile);
                node.Save(layer_noLabelFile);
                Esda.Save(layer_noLabelFile);
                pocos.Save(layer_noLabelFile);
                Pocos_Sinalizacao.Save(layer_noLabelFile);
                boiaMergulho.Save(layer_noLabelFile);
                // After these calls layer_noLabelFile holds everything the collectors produced,
                // and nothing below adds to it before its SaveAll.
                FlexivelMapeado.Save(layer_noLabelFile);


                // Cleared only after the loop and the saves, because every dicionario_* lookup
                // above reads entries keyed by scratch uid.
                clear_dictionaries();

                //Se não tiver Labels:
                layer_noLabelFile.SaveAll();
                // The no-label shapefile is written to disk and added to the map, then the two
                // temporary layers are removed by the names given when they were created.
                this.GIS.Add(layer_noLabelFile);
                this.GIS.Delete("layer_nolabelFile");
                this.GIS.Delete("Layer_noLabel");

                //Label for new file
                layer.SaveAll();
                // Second save of layer: this one writes the fields and records added during the
                // loop, then the layer is shown on the map and its temporary layers are removed by
                // name.
                this.GIS.Add(layer);
                this.GIS.Delete("SHP_NewFileLayer");
                this.GIS.Delete("newFilelayer");
                
                // Releases the map and redraws it, so the new layers and the selected shapes show
                // up together.
                this.GIS.Unlock();
                this.GIS.InvalidateWholeMap();
                // Clearing the status text signals that the cut finished.
                Aviso_SGO.Text = "";

            }
            else
            {
                // A cancelled dialog only reports the cancel; nothing is written and no layer is
                // added to or removed from the map.
                Aviso_SGO.Text = "Cutting Canceled";
                return;
            }

        }

    }
}
