namespace PreciseConverter {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Diagnostics;
    using System.Xml.Linq;


    /* Legenda:
            GCS é o datum atual e PCS é a projeção atual;
            GDS é o datum desejado e PDS é  a projeção desejada;
            input é ENTRADA e output é SAÍDA;

            A classe Form1 é responsável pela GUI do sistema, o trecho que dá inputs do formato de arquivo, GCS,
            PCS, separador e localização do arquivo que deve ser lido.

            A classe Form1 também mostra a criação da função Select_GCS_PCS, que atribui entradas do usuário do tipo
            string (sendo DATUM e PROJEÇÃO) em suas determinadas EPSGs. 

            A função também lida com a nomenclatura do Datum atual e do Datum escolhido, retornando a EPSG,
            o tipo de medida referente ao sistema de coordenadas e a nomenclatura do datum e da projeção
            (tupla com "int, string, string, string")
    */

    public partial class Form1 : System.Windows.Forms.Form
    {
        //----------------------------------------------//


        private (int, string, string, string) Select_GCS_PCS(
            string datum, string proj)
            // tupla com EPSG, medidas do datum atual e nomenclatura do datum atual e da proj
        //----------------------------------------------//
        /*Recebe os valores escolhidos pelos usuarios e os atribui a função que fara a conversão de datum e  projeção *
         */
        {
            int EPSG__ = 0;
            string datum_type = "";
            string datum__ = datum;
            string proj__ = proj;
            switch (datum)
            {
                case "WGS 84":
                    datum__ = "WGS 84";
                    switch (proj)
                    {
                        case "None":
                            {
                                // EPSG codes: 4326 and 4674 are the geographic WGS 84 and SIRGAS
                                // 2000 systems (degrees). 327xx and 3198x are their southern UTM
                                // zones (metres), where the last two digits for WGS 84 and the
                                // last digit for SIRGAS 2000 give the zone number, e.g. 32723 and
                                // 31983 for zone 23S.
                                EPSG__ = 4326; 
                                datum_type = "degree";
                                break;
                            }
                        case "UTM Zone 23S":
                            {
                                EPSG__ = 32723;
                                datum_type = "metre";
                                break;
                            } 
                        case "UTM Zone 24S":
                            {
                                EPSG__ = 32724;
                                datum_type = "metre";
                                break;
                            } 
                        case "UTM Zone 25S":
                            {
                                EPSG__ = 32725;
                                datum_type = "metre";
                                break;
                            } 
                    }
                    break;
                case "SIRGAS 2000":
                    datum__ = "SIRGAS 2000";
                    switch (proj)
                    {
                        case "None":
                            {
                                EPSG__ = 4674;
                                datum_type = "degree";
                                break;
                            }
                        case "UTM Zone 23S":
                            {
                                EPSG__ = 31983;
                                datum_type = "metre";
                                break;
                            } 
                        case "UTM Zone 24S":
                            {
                                EPSG__ = 31984;
                                datum_type = "metre";
                                break;
                            } 
                        case "UTM Zone 25S":
                            {
                                EPSG__ = 31985;
                                datum_type = "metre";
                                break;
                            } 
                    }
                    break;
            }
            // Any datum or projection text not listed falls through with EPSG 0 and an empty unit,
            // and the names are returned as given; callers must treat 0 as "no system".
            return (EPSG__, datum_type, datum__, proj__);
        }

        //----------------------------------------------//

        // Toda vez que o botão "converter" é apertado, a função botao_converter_Click pega a coordenada 
        // que o usuario digitou, a envia ao método que
        // efetua a conversão, para então escreve-la na aba referente.
        private void button_converter_Click_1(object sender, EventArgs e)
        {
            (string output1, string output2, string warning) = convert_coord(longitudeBox0.Text, latitudeBox0.Text);

            //grava as variáveis predeterminadas na janela da saída
            latitudeBox1.Text = output2;
            longitudeBox1.Text = output1;

            //posiciona o cursor no início da coordenada de entrada
            latitudeBox0.Focus();
            // Focus moves to the longitude box last, so that is where the cursor ends up.
            latitudeBox0.SelectionStart = 0;

            //posiciona o cursor no início da coordenada de entrada
            longitudeBox0.Focus();
            longitudeBox0.SelectionStart = 0;

            // entrega o erro
            textBox_warning.Text = warning;
        }

        //----------------------------------------------//


        //Toda vez que o botao de carregar é apertado, a botão_loadfile_Click_1 lê e guarda o caminho do arquivo do tipo string
        //, tal caminho será utilizado para procurar o arquivo pelo programa ao apertar o botão "converter"
        private void button_loadfile_Click_1(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string FILEPATH = openFileDialog1.FileName;
                    string FILEEXTENSION = Path.GetExtension(FILEPATH);

                    // Remembered for the settings file written after a file conversion.
                    lastinputfilepath = FILEPATH;
                    lastinputfileformat = FILEEXTENSION;

                    //escreve o nome do arquivo na janela de texto apropriado
                    textBox_FilePath.Text = FILEPATH;
                    this.FILEPATH = FILEPATH;
                    this.FILEEXTENSION = FILEEXTENSION;

                } // loadarquivo
        }

        //----------------------------------------------//
        //Na botao_convertFile_Click_1, o button_convertFile le a coordenada de entrada, o separador escolhido pelo usuario, 
        //aplica a conversão e altera textos do GUI, com a informação de saída e do erro de conversão
        private void button_convertFile_Click_1(object sender, EventArgs e)
        {
            //variáveis necessárias
            string str_arquivo = "";
            string string_do_arquivo = "";

            string[] fields = { "", "" };
            string separator_not_chr = comboBox_separator.Text;
            string separatorOut = comboBox_separatorOut.Text;
            char separator = '\t';

            //define o separator.char apropriado apartir da opção escolhida na comboBox_separador
            try
            {
                if (separator_not_chr == ";")
                {
                    separator = separator_not_chr[0];
                }
                else if (separator_not_chr == ",")
                {
                    separator = separator_not_chr[0];
                }
                else if (separator_not_chr.Length > 1)
                {
                    if (separator_not_chr == "\t")
                    {
                        separator = '\t';
                    }
                }

                SEPARATOR_char = separator;

                //define o separator.char de saída apropriado apartir da opção escolhida na comboBox_separatorOut
                if (separatorOut == ";")
                {
                    // The same variable is reused for the output separator. When the output box
                    // matches none of the options, it keeps the input separator chosen above
                    // rather than falling back to tab.
                    separator = separatorOut[0];
                }
                else if (separatorOut == ",")
                {
                    separator = separatorOut[0];
                }
                else if (separatorOut.Length == 1)
                {
                    if (separatorOut == "\t")
                    {
                        separator = '\t';
                    }
                }

                SEPARATOR_charOut = separator;


                // salvar último escolhido em arquivo 
                lastinputseparator = SEPARATOR_char;
                lastoutputseparator = SEPARATOR_charOut;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string_do_arquivo = saveFileDialog1.FileName;
                    string outputfileextension = Path.GetExtension(string_do_arquivo);
                    lastoutputfileformat = outputfileextension;

                    using (StreamReader reader = new StreamReader(FILEPATH))
                    {
                        using (StreamWriter writter = new StreamWriter(string_do_arquivo))
                        {
                            //reading each line of the file

                            // loop principal, responsavel por fazer a conversão de ponto a ponto e escrever no arquivo de saída
                            // também lida com possiveis erros e escreve-los na janela marcada
                            while ((str_arquivo = reader.ReadLine()) != null)
                            {
                                // A line with no separator yields a single field, so fields[1]
                                // throws and the outer catch reports the separator hint; lines
                                // written before that stay in the output file. Every line, a
                                // header included, is passed through convert_coord. The warning
                                // box only keeps the last line's message.
                                fields = str_arquivo.Split(SEPARATOR_char);
                                (string output1, string output2, string warning) = convert_coord(fields[0], fields[1]);
                                textBox_warning.Text = warning;
                                str_arquivo = output1 + SEPARATOR_charOut.ToString() + output2;
                                writter.WriteLine(str_arquivo);
                            } // while loop

                            textBox_warning.Text = "Conversion Complete, at file " + saveFileDialog1.FileName;
                            // Lets the form repaint the completion message before the blocking
                            // Process.Start call.
                            Application.DoEvents();

                            // auto abrir excel
                            var startInfo = new System.Diagnostics.ProcessStartInfo(@"C:\Program Files\Microsoft Office\root\Office16\EXCEL.EXE", string_do_arquivo);
                            startInfo.UseShellExecute = true;
                            startInfo.Verb = "runas"; // este verbo solicita acesso administrativo


                            try
                            {
                                Process.Start(startInfo);
                            }
                            catch (Exception ex)
                            {
                                textBox_warning.Text = "Erro ao iniciar o Excel: " + ex.Message;
                            }

                        } // writter using
                    } // reader using
                } // filesaveDialog1

                string filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                filePath = Path.Combine(filePath, "configPreciseConverter.ini");
                // The settings file is one value per line in this fixed order; whatever reads it
                // back must use the same order. It is rewritten even when the save dialog is
                // cancelled.
                string configInputs = lastinputfilepath + "\n" + lastinputseparator + "\n" + lastoutputseparator + "\n" + lastinputfileformat
                    + "\n" + lastoutputfileformat + "\n" + lastinputGCS + "\n" + lastinputPCS + "\n" + lastoutputGCS + "\n" + lastoutputPCS + "\n"
                    + last_SGO_directory + "\n" + last_SHP_directory;
                File.WriteAllText(filePath, configInputs);
            } // try
            catch (Exception error)
            {
                textBox_warning.Text = "ERROR: " + error.Message + " Check if you chose the right separator for CSV data, or if the input file is open in another program";
            } // catch
        } // buttom_convertFile_Click_1

        //----------------------------------------------//


        //Quando o botao "converter" a função buttonkml_trk_Click_1 lê as coordenadas do arquivo KML carregado,
        //converte cada uma e as grava no arquivo de saída escolhido.
        private void buttonkml_trk_Click_1(object sender, EventArgs e)
        {
            bool primeiraVez = true;

            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
            {
                // salvar config dialog2
                string FILEPATHtrk= saveFileDialog2.FileName;
                string FILEEXTENSIONtrk = Path.GetExtension(FILEPATHtrk);
                lastoutputfileformat = FILEEXTENSIONtrk;

                List<(double Longitude, double Latitude)> coordinates = ReadKMLCoordinates(FILEPATHkml);
                using (StreamWriter writer = new StreamWriter(FILEPATHtrk))
                {
                    foreach (var (longitude, latitude) in coordinates)
                    {
                        // Because of the swapped names in ReadKMLCoordinates, "latitude" here is
                        // the KML longitude, so convert_coord receives longitude first, in the
                        // same order the single-point and file converters pass (longitude,
                        // latitude). Invariant culture keeps the decimal point as '.', whatever
                        // the Windows locale is.
                        var (output1, output2, _) = convert_coord(latitude.ToString(CultureInfo.InvariantCulture), longitude.ToString(CultureInfo.InvariantCulture));
                        if(primeiraVez == true)
                        {
                            primeiraVez = false;
                            // Only the first track line gets the " /7,1" suffix after the two zero
                            // columns; every later point is written without it. primeiraVez is
                            // cleared before writing, so an empty KML produces an empty track
                            // file.
                            writer.WriteLine(output1 + "\t" + output2 + "\t0.00\t0.00 /7,1");
                        }
                        else
                        {
                            writer.WriteLine(output1 + "\t" + output2 + "\t0.00\t0.00");
                        }
                    }
                }
            }
        }
        //----------------------------------------------//
        static List<(double Longitude, double Latitude)> ReadKMLCoordinates(string filePath)
        {
            XDocument xmlDoc = XDocument.Load(filePath);
            XNamespace ns = "http://www.opengis.net/kml/2.2";

            return xmlDoc.Descendants(ns + "coordinates")
                         .SelectMany(e => e.Value.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                         .Select(coord =>
                         {
                             // Coordinates were already split on spaces, so a tuple can still
                             // carry line breaks when the KML separates points by newline only;
                             // splitting on '\n' and '\r' as well keeps those from merging into
                             // one number. Any tuple with fewer than two numeric parts aborts the
                             // whole read with a FormatException, so one bad point fails the file.
                             var parts = coord.Split(new[] { ',', '\n', '\r' });
                             if (parts.Length >= 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude) &&
                                 double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude))
                             {
                                 // Each KML coordinate tuple is written "lon,lat[,alt]", so
                                 // parts[0] holds the longitude and parts[1] the latitude. The
                                 // returned tuple carries them under swapped names: the Longitude
                                 // field holds the latitude text value and the Latitude field
                                 // holds the longitude. Callers that deconstruct it by position
                                 // get (latitude, longitude).
                                 return (Longitude: latitude, Latitude: longitude);
                             }
                             throw new FormatException($"Coordenada inválida: {coord}");
                         })
                         .ToList();
        }

        //----------------------------------------------//
        //Quando o botao de carregar é apertado, a função buttonloadtrk_Click_1 guarda o caminho do arquivo de entrada
        private void button_loadtrk_Click_1(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                string FILEPATHkml = openFileDialog2.FileName;
                string FILEEXTENSIONkml = Path.GetExtension(FILEPATHkml);

                //escreve o nome do arquivo na janela de texto apropriado
                textBox_kmlfile.Text = FILEPATHkml;
                this.FILEPATHkml = FILEPATHkml;

                buttonkml_trk.Enabled = true;
            } // loadarquivo
        }


        //----------------------------------------------//
        private void buttonLoadTRK_Click(object sender, EventArgs e)
        {

            openFileDialogTRKFileToConvert.Title = "Carregar Arquivo .trk para conversão";
            openFileDialogTRKFileToConvert.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            openFileDialogTRKFileToConvert.Filter = "trk Files|*.trk";

            if (openFileDialogTRKFileToConvert.ShowDialog() == DialogResult.OK)
            {
                string FILEPATHtrk = openFileDialogTRKFileToConvert.FileName;
                textBoxTrkFile.Text = FILEPATHtrk;
                trkFileParaConverterEmDxfDwg = FILEPATHtrk;
                trkToDXFButton.Enabled = true;
            }
        }

        private void trkToDXFButton_Click(object sender, EventArgs e)
        {

            converterTrkparaDXFouDWG("DXF");
        }
        private void trkToDWGButton_Click(object sender, EventArgs e)
        {
            // This handler passes "DGN", which matches no branch below, so it only adds and then
            // removes the temporary layer without writing a file.
            converterTrkparaDXFouDWG("DGN");

        }

        private void converterTrkparaDXFouDWG(string formatoDeSaida)
        {

            LorlaRel.RENNORIX.DRAROVEL_LayerVector layerTRK = new LorlaRel.RENNORIX.DRAROVEL_LayerVector();

            layerTRK.Name = "LayerParaConversaoDeTrkEmDXFouDWG";
            layerTRK.Params.Line.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            layerTRK.Params.Line.Color = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(255, 255, 255);

            GIS.Add(layerTRK);


            // All track points go into one part of a single polyline, in file order.
            LorlaRel.RENNORIX.DRAROVEL_Shape shpTRK = layerTRK.CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc);

            shpTRK.AddPart();

            using (StreamReader reader = new StreamReader(trkFileParaConverterEmDxfDwg))
            {
                string str_arquivo;
                while ((str_arquivo = reader.ReadLine()) != null)
                {
                    // Fields in the track file are split on spaces and tabs, so the tab-separated
                    // lines written by buttonkml_trk_Click_1 are read too. The first two fields are
                    // parsed as invariant-culture numbers, and nothing catches a parse failure here.
                    str_arquivo = str_arquivo.TrimStart();
                    string[] fields;
                    fields = str_arquivo.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    double longitude = double.Parse(fields[0], CultureInfo.InvariantCulture);
                    double latitude = double.Parse(fields[1], CultureInfo.InvariantCulture);
                    LorlaRel.RENNORIX.DRAROVEL_Point point = new LorlaRel.RENNORIX.DRAROVEL_Point(longitude, latitude);
                    shpTRK.AddPoint(point);
                }

            }


            if (formatoDeSaida == "DXF")
            {
                LorlaRel.RENNORIX.DRAROVEL_LayerDXF layerTRKConvertidoEmDXF = new LorlaRel.RENNORIX.DRAROVEL_LayerDXF();

                layerTRKConvertidoEmDXF.Name = "Layer do Arquivo";
                // The output sits beside the track file, named "<name>DXFconvertido.dxf"; an
                // existing file of that name is overwritten.
                layerTRKConvertidoEmDXF.Path = Path.Combine(Path.GetDirectoryName(trkFileParaConverterEmDxfDwg), Path.GetFileNameWithoutExtension(trkFileParaConverterEmDxfDwg) + "DXFconvertido.dxf");
                layerTRKConvertidoEmDXF.SaveAll();//Isso garante que o layer.Path(ocupado) é liberado
                // The shape built above is the last one in the temporary layer, so GetLastUid
                // fetches it.
                layerTRKConvertidoEmDXF.AddShape(layerTRK.GetShape(layerTRK.GetLastUid()));
                layerTRKConvertidoEmDXF.SaveAll();

                GIS.Add(layerTRKConvertidoEmDXF);
                // The layers are added and then deleted right away, so nothing stays in the
                // viewer. Deleting the temporary layer by name means its name must stay unique
                // within GIS.
                GIS.Delete(layerTRKConvertidoEmDXF.Name);
            }
            GIS.Delete("LayerParaConversaoDeTrkEmDXFouDWG");

        }


    } // class Form1 (conversion related)
}
