/*
 * Main form of a coordinate-conversion tool: it holds the shared form state, builds the starting
 * UI, restores the last session's settings and switches between the tool's screens from the menu.
 * The constructor runs a licence check first, then builds controls, applies the fixed layout
 * through FormatForm1, fills the datum, projection and separator combo boxes, and only then reads
 * an eleven-line settings file from the user's AppData folder. That file's values drive the combo
 * boxes and remember-last fields. convert_coord turns one typed coordinate pair into padded output
 * strings using the coordinate systems picked in the combo boxes. Each menu handler shows one
 * group of controls, hides the rest and sets select_from_SGO. Form1_Resize reads that flag to lay
 * out the map screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using System.Xml.Linq;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Remoting;
using System.Windows.Forms.Design;
using System.Security.Cryptography;

namespace PreciseConverter

{
        public partial class Form1 : Form
    {
        //service variables - viewer parameters
        private string PreciseConverterversion = "1.2.0";
        /// <summary>
        /// Shown only in the About message.
        /// </summary>
        private string releasedate = "18/08/2025";
        private string FILEPATH = ""; // caminho do arquivo convertido
        private string FILEEXTENSION = ""; // extensao do arquivo convertido
        private string FILEPATHkml = "";
        private string trkFileParaConverterEmDxfDwg = "";

        //configurations
        private string lastinputfilepath = "";
        /// <summary>
        /// Starts as a space, so a newly created settings file stores a single space on its
        /// separator lines; that matches no case in the reader and leaves the separator combo boxes
        /// unselected.
        /// </summary>
        private char lastinputseparator = ' ';
        private char lastoutputseparator = ' ';
        /// <summary>
        /// Holds ".txt" or ".csv" once restored from the settings file; any other stored text
        /// leaves it empty.
        /// </summary>
        private string lastinputfileformat = "";
        private string lastoutputfileformat = "";
        /// <summary>
        /// The four GCS/PCS fields are filled from the settings file at startup and overwritten by
        /// convert_coord with whatever Select_GCS_PCS returns for the current combo box text.
        /// </summary>
        private string lastinputGCS = "";
        private string lastoutputGCS = "";
        private string lastinputPCS = "";
        private string lastoutputPCS = "";
        private string last_SGO_directory = "";
        private string last_SHP_directory = "";

        //dicionario para editores multiplo de arquivos
        Dictionary<long, Tuple<string,string>> dicionario_anc_acessorios = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_anc_evento = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_anc_fixacao = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_anc_linha = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_batimetria = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_cabo_fibra_otica = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_duto_acessorio = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_duto_conexao = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_duto_cruzamento = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_duto_evento = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_duto_flexivel_umbilical = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_duto_rigido = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_eq_outros = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_eq_plantas = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_obstaculo_linear = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_obstaculo_pontual = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_pocos = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_pocos_sinalizacao = new Dictionary<long, Tuple<string, string>>();
        Dictionary<long, Tuple<string, string>> dicionario_projetos = new Dictionary<long, Tuple<string, string>>();


        /// <summary>
        /// Transverse Mercator parameters for zone 24 south: the central meridian follows 6 × 24 −
        /// 183 = −39, 0.9996 is the UTM scale factor, and the 10,000,000 false northing is the
        /// southern-hemisphere offset.
        /// </summary>
        DRAROVEL_CSProjParameters parameters = new DRAROVEL_CSProjParameters()
        {
            CentralMeridian = -39,
            LatitudeOfOrigin = 0.0,
            FalseEasting = 500000.0,
            FalseNorthing = 10000000.0,
            ScaleFactor = 0.9996,
            Zone = 24
        };
        /// <summary>
        /// Both systems are replaced on every convert_coord call, so their values between calls are
        /// only whatever the last conversion chose.
        /// </summary>
        DRAROVEL_CSCoordinateSystem inPoint_system = new DRAROVEL_CSCoordinateSystem();
        DRAROVEL_CSCoordinateSystem outPoint_system = new DRAROVEL_CSCoordinateSystem();

        /// <summary>
        /// Order matters here: the settings file sets SelectedIndex and FilterIndex, so it can only
        /// be read after InitializeComponent and after the combo boxes have their items; a
        /// SelectedIndex of 2 on an empty list would throw.
        /// </summary>
        public Form1()
        {
            // Only the third item of the tuple from Verifydll is checked; when it is false the
            // user is told and the process exits before any control is created.
            if (!Verifydll().Item3)
            {
                MessageBox.Show("Sua Licença do PreciseNav está expirada, entre em contato com a Acme Tecnologia para renovação", "Licença Expirada", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                System.Environment.Exit(0);
            }
            

            // FormatForm1 relies on controls that InitializeComponent creates, so it must come
            // after it.
            InitializeComponent();

            FormatForm1();

            Aviso_SGO.Text = "";

            // The viewer window is made a child of this form.
            viewer = new DRAROVEL_ViewerWnd();
            viewer.Parent = this;

            this.ActiveControl = GIS;

            // Mouse and extra-paint handlers for the map control are wired once here and stay
            // attached while the map is hidden on the other screens.
            GIS.MouseMove += new MouseEventHandler(GIS_MouseMove);
            GIS.MouseDown += new MouseEventHandler(GIS_MouseDown);
            GIS.MouseWheel += new MouseEventHandler(GIS_MouseWheel);
            GIS.MouseUp += new MouseEventHandler(GIS_MouseUp);
            GIS.PaintExtraEvent += new DRAROVEL_RendererEvent(GIS_PaintExtraEvent);

            GIS.View3D = true;

            //add itens na conversão de ponto - combobox, combo box de dados
            comboBox_DatumIn.Items.Add("WGS 84");
            comboBox_DatumIn.Items.Add("SIRGAS 2000");
            comboBox_DatumIn.SelectedIndex = 0;
            comboBox_ProjIn.Items.Add("None");
            comboBox_ProjIn.Items.Add("UTM Zone 23S");
            comboBox_ProjIn.Items.Add("UTM Zone 24S");
            comboBox_ProjIn.Items.Add("UTM Zone 25S");
            comboBox_ProjIn.SelectedIndex = 0;
            comboBox_DatumOut.Items.Add("WGS 84");
            comboBox_DatumOut.Items.Add("SIRGAS 2000");
            comboBox_DatumOut.SelectedIndex = 0;
            comboBox_ProjOut.Items.Add("None");
            comboBox_ProjOut.Items.Add("UTM Zone 23S");
            comboBox_ProjOut.Items.Add("UTM Zone 24S");
            comboBox_ProjOut.Items.Add("UTM Zone 25S");
            comboBox_ProjOut.SelectedIndex = 0;
            // Separators are added as char items in the order tab, comma, semicolon, which the
            // reader maps to indexes 0, 1 and 2.
            comboBox_separator.Items.Add('\t');
            comboBox_separator.Items.Add(',');
            comboBox_separator.Items.Add(';');
            comboBox_separatorOut.Items.Add('\t');
            comboBox_separatorOut.Items.Add(',');
            comboBox_separatorOut.Items.Add(';');
            openFileDialog1.Title = "Selecione um arquivo";
            // FilterIndex is 1-based, so index 1 is the text filter and 2 is the CSV filter; the
            // settings reader relies on this order.
            openFileDialog1.Filter = "Text Files|*.txt|CSV Files|*.csv";
            openFileDialog1.InitialDirectory = System.AppDomain.CurrentDomain.BaseDirectory;

            
            saveFileDialog1.Title = "Salvar Arquivo";
            // Save dialogs open in AppData, while the open dialogs start in the application's own
            // folder.
            saveFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            saveFileDialog1.Filter = "Text Files|*.txt|CSV Files|*.csv";

            //add itens na conversão arquivos
            openFileDialog2.Title = "Selecione um arquivo KML";
            openFileDialog2.Filter = "KML Files|*.kml";
            openFileDialog2.InitialDirectory = System.AppDomain.CurrentDomain.BaseDirectory;

            saveFileDialog2.Title = "Salvar Arquivo .trk";
            saveFileDialog2.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            saveFileDialog2.Filter = "trk Files|*.trk";

            // No initial directory is set for this dialog here.
            saveFileDialog3.Title = "Salvar Arquivo SHP";
            saveFileDialog3.Filter = "SHP Files|*.shp";

            openFileDialog4.Title = "Abrir um ou múltiplos arquivo(s) SHP";
            openFileDialog4.Filter = "SHP Files|*.shp";
            // Multiselect lets the SHP loader receive several files in one pick.
            openFileDialog4.Multiselect = true;

            //lendo arquivo de configuração da ultima operação
            string configDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            configDirectory = Path.Combine(configDirectory, "configPreciseConverter.ini");

            // A missing file is created from the current field defaults, so the read below always
            // finds a file; its first line is empty and its separator lines hold a space.
            if (!File.Exists(configDirectory))
            {
                // Eleven newline-separated values in the order: input path, input separator,
                // output separator, input format, output format, input GCS, input PCS, output GCS,
                // output PCS, SGO folder, SHP folder; the reader below indexes lines in this same
                // order.
                File.WriteAllText(configDirectory, lastinputfilepath + "\n" + lastinputseparator + "\n" + lastoutputseparator + "\n" + lastinputfileformat + "\n" +
                    lastoutputfileformat + "\n" + lastinputGCS+ "\n" + lastinputPCS + "\n" + lastoutputGCS + "\n" + lastoutputPCS + "\n" + last_SGO_directory + "\n" + last_SHP_directory);
            }

            // Each line is matched by its position i; a shorter file leaves later fields at their
            // defaults, and lines after index 10 are read but ignored.
            using (StreamReader reader = new StreamReader(configDirectory))
            {
                int i = 0;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (i == 0)
                    {
                        lastinputfilepath = line;
                    }
                    if (i == 1)
                    {
                        // A line that matches none of the three separators leaves both the combo
                        // box and the field unchanged.
                        switch(line) {
                            // The file holds a real tab character here, since the writer puts the
                            // char itself on the line.
                            case "\t":
                                comboBox_separator.SelectedIndex = 0;
                                lastinputseparator = '\t';
                                break;
                            case @",":
                                comboBox_separator.SelectedIndex = 1;
                                lastinputseparator = ',';
                                break;
                            case @";":
                                comboBox_separator.SelectedIndex = 2;
                                lastinputseparator = ';';
                                break;
                        }
                    }
                    if (i == 2)
                    {
                        switch (line)
                        {
                            case "\t":
                                comboBox_separatorOut.SelectedIndex = 0;
                                lastoutputseparator = '\t';
                                break;
                            case @",":
                                comboBox_separatorOut.SelectedIndex = 1;
                                lastoutputseparator = ',';
                                break;
                            case @";":
                                comboBox_separatorOut.SelectedIndex = 2;
                                lastoutputseparator = ';';
                                break;
                        }
                    }
                    if (i == 3)
                    {
                        switch (line)
                        {
                            // Sets the open dialog's filter to the last input type: ".txt" selects
                            // filter 1, ".csv" selects filter 2.
                            case @".txt":
                                openFileDialog1.FilterIndex = 1;
                                lastinputfileformat = line;
                                break;
                            case @".csv":
                                openFileDialog1.FilterIndex = 2;
                                lastinputfileformat = line;
                                break;
                        }
                    }
                    if (i == 4)
                    {
                        switch (line)
                        {
                            case @".txt":
                                saveFileDialog1.FilterIndex = 1;
                                lastoutputfileformat = line;
                                break;
                            case @".csv":
                                saveFileDialog1.FilterIndex = 2;
                                lastoutputfileformat = line;
                                break;
                        }
                    }

                    if(i==5)
                    {
                        switch (line)
                        {
                            // Only "WGS 84" is matched on this line; any other stored datum,
                            // including "SIRGAS 2000", leaves the combo box at index 0 and
                            // lastinputGCS empty.
                            case @"WGS 84":
                                comboBox_DatumIn.SelectedIndex = 0;
                                lastinputGCS = line;
                                break;
                        }
                    }

                    if (i == 6)
                    {
                        switch (line)
                        {
                            // Each case selects the projection item at the matching index set up
                            // in the constructor.
                            case @"None":
                                comboBox_ProjIn.SelectedIndex = 0;
                                lastinputPCS = line;
                                break;
                            case @"UTM Zone 23S":
                                comboBox_ProjIn.SelectedIndex = 1;
                                lastinputPCS = line;
                                break;
                            case @"UTM Zone 24S":
                                comboBox_ProjIn.SelectedIndex = 2;
                                lastinputPCS = line;
                                break;
                            case @"UTM Zone 25S":
                                comboBox_ProjIn.SelectedIndex = 3;
                                lastinputPCS = line;
                                break;
                        }
                    }

                    if (i == 7)
                    {
                        switch (line)
                        {
                            // As with the input datum, only "WGS 84" is restored on this line;
                            // other text leaves index 0 and an empty field.
                            case @"WGS 84":
                                comboBox_DatumOut.SelectedIndex = 0;
                                lastoutputGCS = line;
                                break;
                        }
                    }

                    if (i == 8)
                    {
                        switch (line)
                        {
                            case @"None":
                                comboBox_ProjOut.SelectedIndex = 0;
                                lastoutputPCS = line;
                                break;
                            case @"UTM Zone 23S":
                                comboBox_ProjOut.SelectedIndex = 1;
                                lastoutputPCS = line;
                                break;
                            case @"UTM Zone 24S":
                                comboBox_ProjOut.SelectedIndex = 2;
                                lastoutputPCS = line;
                                break;
                            case @"UTM Zone 25S":
                                comboBox_ProjOut.SelectedIndex = 3;
                                lastoutputPCS = line;
                                break;
                        }
                    }

                    if (i == 9)
                    {
                        // Folder paths are taken as stored, with no check that they still exist.
                        last_SGO_directory = line;
                    }

                    if (i == 10)
                    {
                        last_SHP_directory = line;
                    }

                    i++;

                }
            }

        }

        /// <summary>
        /// Links the legend control to the map control so it lists the map's layers, and puts the
        /// version in the window title.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            draroVel_ControlLegend1.GIS_Viewer = GIS;
            this.Text = "PreciseConverter " + PreciseConverterversion;
        }

        /// <summary>
        /// Returns the converted pair as two fixed-width strings plus an error message that is
        /// empty on success. The source and target coordinate systems come from the current combo
        /// box text at each call, not from cached fields.
        /// </summary>
        private (string, string, string) convert_coord(string longitude, string latitude)
        {
            double longitude_in_double;
            double latitude_in_double;

            int newEPSG;

            string coord_type;

            string first_axis = "";
            string second_axis = "";
            string error_msg = "";

            DRAROVEL_Point inPoint;
            DRAROVEL_Point outPoint;

            double aux;

            // Both strings must parse with the invariant culture, so only a dot works as the
            // decimal mark; "-39,5" fails here.
            if (!(double.TryParse(latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out aux) && double.TryParse(longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out aux)))
            {
                // If either value fails to parse, both become 0.0 and the conversion still runs,
                // so the caller gets numbers for the point (0, 0) together with the warning text.
                longitude_in_double = 0.0;
                latitude_in_double = 0.0;
                error_msg = "Invalid coordinate, check out for any chars that aren't number or decimal point (.) on the input. Output values may be wrong";
            }
            else
            {
                longitude_in_double = double.Parse(longitude, CultureInfo.InvariantCulture);
                latitude_in_double = double.Parse(latitude, CultureInfo.InvariantCulture);
            }

            (newEPSG, coord_type, lastinputGCS, lastinputPCS) = Select_GCS_PCS(comboBox_DatumIn.Text, comboBox_ProjIn.Text);
            inPoint_system = DRAROVEL_CSFactory.ByEPSG(newEPSG);
            (newEPSG, coord_type, lastoutputGCS, lastoutputPCS) = Select_GCS_PCS(comboBox_DatumOut.Text, comboBox_ProjOut.Text);
            outPoint_system = DRAROVEL_CSFactory.ByEPSG(newEPSG);

            // Longitude is passed as X and latitude as Y.
            inPoint = DRAROVEL_Utils.GisPoint(longitude_in_double, latitude_in_double);
            outPoint = outPoint_system.FromCS(inPoint_system, inPoint);

            // Degrees get nine decimals padded to 18 characters: an X of −39.5 prints as
            // "-39.500000000", 13 characters, so five spaces are added in front.
            if (coord_type == "degree")
            {
                first_axis = outPoint.X.ToString("0.000000000", CultureInfo.InvariantCulture);
                first_axis = first_axis.PadLeft(18, ' ');
                second_axis = outPoint.Y.ToString("0.000000000", CultureInfo.InvariantCulture);
                second_axis = second_axis.PadLeft(18, ' ');
            }
            else if (coord_type == "metre")
            {
                // Metres get one decimal padded to 10 characters: 500000 becomes "500000.0" with
                // two leading spaces, while 10000000 becomes "10000000.0", already 10 characters,
                // with no padding.
                first_axis = outPoint.X.ToString("0.0", CultureInfo.InvariantCulture);
                first_axis = first_axis.PadLeft(10, ' ');
                second_axis = outPoint.Y.ToString("0.0", CultureInfo.InvariantCulture);
                second_axis = second_axis.PadLeft(10, ' ');
            }

            // If coord_type is neither "degree" nor "metre", both axis strings stay empty.
            return (first_axis, second_axis, error_msg);
        }

        /// <summary>
        /// Sets the starting screen, which is point conversion, and computes the fixed positions
        /// for every screen's controls. The map-screen sizes are computed for a 1000 × 800 window
        /// even though the form starts at 770 × 440.
        /// </summary>
        public void FormatForm1()
        {
            select_from_SGO = false;

            this.Size = new System.Drawing.Size(770, 440);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            
            GIS.BackColor = Color.Black;
            label17.ForeColor = Color.White;
            label17.BackColor = Color.Black;
            label17.Text = "X = 0 Y = 0";

            progressBar1.Minimum = 0;
            // The bar's maximum comes from AMOUNT_of_open_files as it stands when the form is
            // built, with steps of 1.
            progressBar1.Maximum = AMOUNT_of_open_files;
            progressBar1.Step = 1;
            radioBtn_Drag.Checked = true;

            //tela inicial
            convertPointBox.Visible = true;
            convertfileBox.Visible = false;
            kml_trkBox.Visible = false;
            groupBoxTRKtoDXF.Visible = false;
            fitSHPBox.Visible = false;
            GIS.Visible = false;
            DatumProjBox.Visible = true;
            textBox_warning.Visible = true;
            Load_SHP_btn.Visible = false;
            shp_fileListBox.Visible = false;
            draroVel_ControlLegend1.Visible = false;
            label17.Visible = false;
            Aviso_SGO.Visible = false;
            groupBox5.Visible = false;
            label19.Visible = false;
            progressBar1.Visible = false;
            label20.Visible = false;
            groupBox7.Visible = false;
            Symbols_radiobtn.Checked = true;
            radiobtn_Area.Visible = false;
            radioBtn_Drag.Visible = false;


            // The marginleft field first holds the horizontal offset that centres the point box in
            // the client area, and every main group box shares that left edge.
            marginleft = (ClientSize.Width - convertPointBox.Width) / 2;
            convertPointBox.Left = marginleft;
            convertfileBox.Left = marginleft;
            kml_trkBox.Left = marginleft;
            // The TRK-to-DXF box sits to the right of the KML box, one margin further over.
            groupBoxTRKtoDXF.Left = kml_trkBox.Right + marginleft;
            fitSHPBox.Left = marginleft;
            GIS.Left = marginleft;

            // The field is then reused as a fixed 40-pixel margin, and this is the value the KML
            // menu handler later reads.
            marginleft = 40;
            DatumProjBox.Left = marginleft;
            textBox_warning.Left = marginleft;

            //separacao do form
            int separationSpace = (ClientSize.Height - menuStrip1.Height - (convertPointBox.Height + DatumProjBox.Height + textBox_warning.Height)) / 4;

            //tela inicial
            convertPointBox.Width = 770 - 2 * marginleft;
            DatumProjBox.Width = 770 - 2 * marginleft;
            textBox_warning.Width = 770 - 2 * marginleft;
            fitSHPBox.Width = 770 - 2 * marginleft;
            // The map leaves room on its right for a column as wide as the Load SHP button, which
            // the list box and legend also use.
            GIS.Width = 1000 - 2 * marginleft - Load_SHP_btn.Width;
            shp_fileListBox.Width = Load_SHP_btn.Width;
            draroVel_ControlLegend1.Width = Load_SHP_btn.Width;
            radioBtn_Drag.Left = 30;
            radiobtn_Area.Left = radioBtn_Drag.Left + radioBtn_Drag.Width;
            radioBtn_Drag.Top = toolStripMenuItem1.Height + 10;
            radiobtn_Area.Top = toolStripMenuItem1.Height + 10;

            // The map height is based on the 800-pixel height of the map screen, not the current
            // form height.
            GIS.Height = 800 - menuStrip1.Height - 100;
            // The file list takes half of the height left under the button, and the legend takes
            // all of it.
            shp_fileListBox.Height = (GIS.Height - Load_SHP_btn.Height - 40) / 2;
            draroVel_ControlLegend1.Height = GIS.Height - Load_SHP_btn.Height - 40;
            shp_fileListBox.Left = marginleft + GIS.Width + 20;
            Load_SHP_btn.Left = marginleft + GIS.Width + 20;
            draroVel_ControlLegend1.Left = marginleft + GIS.Width + 20;
            label17.Left = marginleft;
            label20.Left = marginleft;

            // All group boxes start at the same top, one gap below the menu, because only one of
            // them is visible at a time.
            convertPointBox.Top = separationSpace + menuStrip1.Height;
            convertfileBox.Top = separationSpace + menuStrip1.Height;
            kml_trkBox.Top = separationSpace + menuStrip1.Height;
            groupBoxTRKtoDXF.Top = separationSpace + menuStrip1.Height;
            fitSHPBox.Top = separationSpace + menuStrip1.Height;
            // The datum box sits one gap below the point box, and the warning box one gap below
            // that.
            DatumProjBox.Top = 2 * separationSpace + convertPointBox.Height + menuStrip1.Height;
            textBox_warning.Top = 3 * separationSpace + convertPointBox.Height + DatumProjBox.Height + menuStrip1.Height;
            GIS.Top = separationSpace + menuStrip1.Height;
            Load_SHP_btn.Top = separationSpace + menuStrip1.Height;
            shp_fileListBox.Top = separationSpace + menuStrip1.Height + Load_SHP_btn.Height + 20;
            draroVel_ControlLegend1.Top = separationSpace + menuStrip1.Height + Load_SHP_btn.Height + 40;
            // The coordinate readout sits 20 pixels under the map, and label20 sits 20 pixels
            // above the readout.
            label17.Top = GIS.Top + GIS.Height + 20;
            label20.Top = label17.Top - 20;
            // The SGO notice is placed to the right of both radio buttons on the line under the
            // menu, and label19 with the progress bar follows it further right.
            Aviso_SGO.Left = radioBtn_Drag.Left + radioBtn_Drag.Width + radiobtn_Area.Width + 70;
            Aviso_SGO.Top = toolStripMenuItem1.Height + 12;

            //layer
            groupBox5.Left = 30;
            groupBox5.Top = GIS.Top + GIS.Height+10;

            groupBox7.Left = groupBox5.Left + groupBox5.Width + 30;
            groupBox7.Top = groupBox5.Top;

            label19.Top = toolStripMenuItem1.Height + 8;
            label19.Left = Aviso_SGO.Left + Aviso_SGO.Width + 280;
            progressBar1.Top = label19.Top;
            progressBar1.Left = label19.Left + label19.Width;

            //botões
            int left_button_posi = (convertPointBox.Width - button_converter.Width) / 2;
            button_converter.Left = left_button_posi;

            // Only the font size changes to 12; each box keeps its font family.
            longitudeBox0.Font = new Font(longitudeBox0.Font.FontFamily, 12);
            latitudeBox0.Font = new Font(latitudeBox0.Font.FontFamily, 12);
            longitudeBox1.Font = new Font(longitudeBox1.Font.FontFamily, 12);
            latitudeBox1.Font = new Font(latitudeBox1.Font.FontFamily, 12);
        }

        // functions called on menu strip items

        private void toolStripTextBox1_Click(object sender, EventArgs e)
        {
            select_from_SGO = false;
            this.Size = new System.Drawing.Size(770, 440);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;

            convertPointBox.Visible = true;
            convertfileBox.Visible = false;
            kml_trkBox.Visible = false;
            groupBoxTRKtoDXF.Visible = false;
            fitSHPBox.Visible = false;
            GIS.Visible = false;
            DatumProjBox.Visible = true;
            textBox_warning.Visible = true;
            Load_SHP_btn.Visible = false;
            shp_fileListBox.Visible = false;
            draroVel_ControlLegend1.Visible = false;
            label17.Visible = false;
            radiobtn_Area.Visible = false;
            radioBtn_Drag.Visible = false;
            Aviso_SGO.Visible = false;
            groupBox5.Visible = false;
            label20.Visible = false;
            groupBox7.Visible = false;


            // The point box is centred again for the current client width, since the window may
            // have been resized on another screen.
            int centeredLeft = (ClientSize.Width - convertPointBox.Width) / 2;
            convertPointBox.Left = centeredLeft;

            comboBox_DatumIn.Enabled = true;
            comboBox_ProjIn.Enabled = true;
            comboBox_DatumOut.Enabled = true;
            comboBox_ProjOut.Enabled = true;

            label19.Visible = false;
            progressBar1.Visible = false;

        }

        /// <summary>
        /// Shows the file-conversion screen with all datum and projection choices enabled; the
        /// group box keeps the position set by FormatForm1.
        /// </summary>
        private void toolStripTextBox2_Click(object sender, EventArgs e)
        {
            select_from_SGO = false;
            this.Size = new System.Drawing.Size(770, 440);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;

            convertPointBox.Visible = false;
            convertfileBox.Visible = true;
            kml_trkBox.Visible = false;
            groupBoxTRKtoDXF.Visible = false;
            fitSHPBox.Visible = false;
            GIS.Visible = false;
            DatumProjBox.Visible = true;
            textBox_warning.Visible = true;
            Load_SHP_btn.Visible = false;
            shp_fileListBox.Visible = false;
            draroVel_ControlLegend1.Visible = false;
            label17.Visible = false;
            radiobtn_Area.Visible = false;
            radioBtn_Drag.Visible = false;
            Aviso_SGO.Visible = false;
            groupBox5.Visible = false;
            label20.Visible = false;
            groupBox7.Visible = false;

            comboBox_DatumIn.Enabled = true;
            comboBox_ProjIn.Enabled = true;
            comboBox_DatumOut.Enabled = true;
            comboBox_ProjOut.Enabled = true;

            label19.Visible = false;
            progressBar1.Visible = false;
        }
        /// <summary>
        /// Shows the KML-to-TRK and TRK-to-DXF screens side by side. The input system is fixed to
        /// the first items, WGS 84 with no projection, and locked, while the output system stays
        /// selectable.
        /// </summary>
        private void toolStripTextBox3_Click(object sender, EventArgs e)
        {
            select_from_SGO = false;
            this.Size = new System.Drawing.Size(770, 440);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;

            // The second size replaces the first: the width fits both boxes plus three margins
            // using the marginleft field, which FormatForm1 sets to 40.
            this.Size = new System.Drawing.Size(kml_trkBox.Width + groupBoxTRKtoDXF.Width + 3 * marginleft, 440);

            convertPointBox.Visible = false;
            convertfileBox.Visible = false;
            kml_trkBox.Visible = true;

            buttonkml_trk.FlatStyle = FlatStyle.Flat;
            // Both action buttons start disabled on entering this screen.
            buttonkml_trk.Enabled = false;

            groupBoxTRKtoDXF.Visible = true;
            trkToDXFButton.FlatStyle = FlatStyle.Flat;
            trkToDXFButton.Enabled = false;

            fitSHPBox.Visible = false;
            GIS.Visible = false;
            DatumProjBox.Visible = true;
            textBox_warning.Visible = true;
            Load_SHP_btn.Visible = false;
            shp_fileListBox.Visible = false;
            draroVel_ControlLegend1.Visible = false;
            label17.Visible = false;
            radiobtn_Area.Visible = false;
            radioBtn_Drag.Visible = false;
            Aviso_SGO.Visible = false;
            groupBox5.Visible = false;
            label20.Visible = false;
            groupBox7.Visible = false;

            comboBox_DatumIn.Enabled = false;
            comboBox_ProjIn.Enabled = false;
            comboBox_DatumIn.SelectedIndex = 0;
            comboBox_ProjIn.SelectedIndex = 0;
            comboBox_DatumOut.Enabled = true;
            comboBox_ProjOut.Enabled = true;

            label19.Visible = false;
            progressBar1.Visible = false;
        }

        /// <summary>
        /// Switches to the map screen for selecting from SHP files. select_from_SGO is set before
        /// the size change so the Resize event that the new size raises already lays out the map
        /// controls.
        /// </summary>
        private void selectFenceFromSHPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            select_from_SGO = true;

            this.Size = new System.Drawing.Size(1000, 800);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;

            convertPointBox.Visible = false;
            convertfileBox.Visible = false;
            kml_trkBox.Visible = false;
            groupBoxTRKtoDXF.Visible = false;
            fitSHPBox.Visible = false;
            GIS.Visible = true;
            DatumProjBox.Visible = false;
            textBox_warning.Visible = false;
            Load_SHP_btn.Visible = true;
            shp_fileListBox.Visible = false;
            draroVel_ControlLegend1.Visible = true;
            label17.Visible = true;
            groupBox5.Visible = true;
            label20.Visible = true;
            groupBox7.Visible = true;

            // All four datum and projection combo boxes are locked, and the input side is reset to
            // index 0.
            comboBox_DatumIn.Enabled = false;
            comboBox_ProjIn.Enabled = false;
            comboBox_DatumIn.SelectedIndex = 0;
            comboBox_ProjIn.SelectedIndex = 0;
            comboBox_DatumOut.Enabled = false;
            comboBox_ProjOut.Enabled = false;

            //para enable pan and zoom
            radioBtn_Drag.Visible = true;
            radiobtn_Area.Visible = true;
            Aviso_SGO.Visible = true;

            label19.Visible = true;
            progressBar1.Visible = true;
        }

        /// <summary>
        /// Closing the main form ends the application's main window.
        /// </summary>
        private void toolStripTextBox4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A new zone-table window opens on every click, and it is modeless, so several can be open
        /// together.
        /// </summary>
        private void showZoneTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form2 secondform = new Form2();
            secondform.Show();
        }

        /// <summary>
        /// Builds the About text from the version and release-date fields, one item per line.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show( "PreciseConverter " + PreciseConverterversion +"\nAcme Tecnologia\nRelease: " + releasedate + "\nwww.acme-tecnologia.example", "About PreciseConverter", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void GIS_Paint(object sender, PaintEventArgs e)
        {

        }

        private void draroVel_ControlLegend1_Paint(object sender, PaintEventArgs e)
        {
        }
        /// <summary>
        /// Lays out the map screen from the current window size, only while select_from_SGO is
        /// true; on the other screens resizing moves nothing.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // These locals hide the marginleft field, so this layout always uses 30 pixels and
            // leaves the field's value untouched.
            int marginleft = 30; // Margem esquerda desejada
            int margintop = 30; // Margem superior desejada
            
            if (select_from_SGO)
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

                // The map fills the window except 250 pixels on the right and 150 under the menu:
                // at 1000 × 800 with a 24-pixel menu it is 720 × 626 at left 30.
                GIS.Width = this.Width - marginleft - 250;
                GIS.Height = this.Height - menuStrip1.Height - 150;
                GIS.Top = margintop + menuStrip1.Height;
                GIS.Left = marginleft;

                // The button takes the rest of the width: 1000 − 720 − 30 = 250 pixels, starting
                // at x = 750, and the legend below it starts at the same x.
                Load_SHP_btn.Width = this.Width - GIS.Width - GIS.Left;
                Load_SHP_btn.Left = GIS.Width + GIS.Left;
                Load_SHP_btn.Top = GIS.Top;

                draroVel_ControlLegend1.Width = 230;
                // The legend fills the map's height below the Load SHP button.
                draroVel_ControlLegend1.Height = GIS.Height - Load_SHP_btn.Height ;
                draroVel_ControlLegend1.Left = GIS.Width + marginleft;
                draroVel_ControlLegend1.Top = Load_SHP_btn.Top + Load_SHP_btn.Height;

                label17.Left = marginleft + 10;
                // The readout is placed from the menu item's height plus the map height, and
                // label20 sits 20 pixels above it.
                label17.Top = toolStripMenuItem1.Height + GIS.Height;

                label20.Left = label17.Left;
                label20.Top = label17.Top - 20;

                //layer
                groupBox5.Top = GIS.Top + GIS.Height + 10;
                groupBox7.Top = groupBox5.Top;

                label19.Visible = true;
                progressBar1.Visible = true;
            }
             

        }


        private void GIS_Resize(object sender, EventArgs e)
        {

        }

    }
}
